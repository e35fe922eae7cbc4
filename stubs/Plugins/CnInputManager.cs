// Stand-in for the on-screen joystick kit (CnControls): the joystick's axes are the host's input axes.
using UnityEngine;

namespace CnControls
{
    public static class CnInputManager
    {
        public static float GetAxis(string axisName) => Input.GetAxis(axisName);
    }
}
