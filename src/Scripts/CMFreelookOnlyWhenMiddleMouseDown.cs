/*
 * Routes Cinemachine's axis reads through GetAxisCustom, so "Mouse X" and "Mouse Y" return 0
 * unless mouse button 1 is held; other axes pass through.
 */
using UnityEngine;
using Cinemachine;

public class CMFreelookOnlyWhenMiddleMouseDown : MonoBehaviour
{
    private void Start()
    {
        // This is a static delegate, so the override reaches beyond this object.
        CinemachineCore.GetInputAxis = GetAxisCustom; 
    }

    public float GetAxisCustom(string axisName)
    {
        if (axisName == "Mouse X")
        {
            if (Input.GetMouseButton(1))
                return Input.GetAxis("Mouse X");
            else
                return 0;
        }
        else if (axisName == "Mouse Y")
        {
            if (Input.GetMouseButton(1))
                return Input.GetAxis("Mouse Y");
            else
                return 0;
        }
        return Input.GetAxis(axisName);
    }
}
