using System;
using System.Runtime.InteropServices;
using pelravik.lib;

namespace Belrivel.CStoCPP3D
{
    public class Engine
    {
        /// <summary>
        /// Null means no renderer, and every method then returns its failure value.
        /// </summary>
        unsafe nmRender *pnmRender;
        /// <summary>
        /// Exposed for callers to compare against native error codes when a device is lost.
        /// </summary>
        public static uint DeviceLostErrorCode = 0x88760868;

        public static void AllocConsole()
        {
            _Module.AllocConsole();
        }

        public unsafe Engine()
        {
            pnmRender = null;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool CreatePrimaryDeviceSurface(IntPtr hwnd, [MarshalAs(UnmanagedType.U1)] bool PresentImmediate)
        {
            nmPrimaryDeviceSurface* pnmPrimaryDeviceSurface;
            bool Flag = false;

            if (pnmRender != null)
            {
                pnmPrimaryDeviceSurface = pnmRender->CreatePrimaryDeviceSurface((Int32)hwnd.ToInt64());
                if (pnmPrimaryDeviceSurface != null)
                {
                    // Set before Test so that the test runs with the chosen present mode.
                    pnmPrimaryDeviceSurface->SetPresentImmediate(PresentImmediate);
                    if (pnmPrimaryDeviceSurface->Test())
                    {
                        Flag = true;
                    }
                }
            }
            return Flag;
        }

        public unsafe UInt64 CreateNode()
        {
            Int64 RetVal = 0;
            // Reads the field once so the null check and the call use the same pointer.
            nmRender* pnmRenderLocal = pnmRender;

            if (pnmRenderLocal != null)
            {
                RetVal = (Int64)pnmRenderLocal->CreateNode();
            }
            return (UInt64)RetVal;
        }
    };
}
