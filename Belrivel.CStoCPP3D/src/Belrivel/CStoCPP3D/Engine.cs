/*
 * Wraps one native renderer for managed callers. Startup creates it and stores its pointer, which
 * CreatePrimaryDeviceSurface and CreateNode then use, so those two return false or 0 until Startup
 * succeeds. Pointers cross the boundary as UInt64 handles. CheckD3DDevice and ResetD3DDevice take
 * such a handle back instead of reading the stored pointer.
 */
using System;
using System.Runtime.InteropServices;
using pelravik.lib;

namespace Belrivel.CStoCPP3D
{
    public class Engine
    {
        /// <summary>
        /// Null until Startup creates the renderer; the instance methods read it.
        /// </summary>
        unsafe nmRender *pnmRender;
        public static uint DeviceLostErrorCode = 0x88760868;

        public static void AllocConsole()
        {
            _Module.AllocConsole();
        }

        public unsafe Engine()
        {
            pnmRender = null;
        }

        /// <summary>
        /// Starts the renderer and returns its handle; 0 means failure, with the reason in error.
        /// </summary>
        public unsafe UInt64 Startup(ref string error)
        {
            pnmRender = nmRender.Create();
            if (pnmRender == null)
            {
                error = "Unable to create the renderer";
            }
            // The pointer itself is the handle, so a failed create returns 0.
            return (UInt64)pnmRender;
        }

        /// <summary>
        /// False when the device of the renderer behind renderHandle is lost and must be reset.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool CheckD3DDevice(UInt64 renderHandle, ref uint canSaveAccess)
        {
            nmRender* pRender = (nmRender*)renderHandle;
            // The null test short-circuits, so a 0 handle returns false without dereferencing;
            // canSaveAccess is passed by reference to CheckDevice.
            return pRender != null && pRender->CheckDevice(ref canSaveAccess);
        }

        public unsafe void ResetD3DDevice(UInt64 renderHandle)
        {
            nmRender* pRender = (nmRender*)renderHandle;
            // A 0 handle makes the reset a no-op.
            if (pRender != null)
            {
                pRender->ResetDevice();
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool CreatePrimaryDeviceSurface(IntPtr hwnd, [MarshalAs(UnmanagedType.U1)] bool PresentImmediate)
        {
            nmPrimaryDeviceSurface* pnmPrimaryDeviceSurface;
            bool Flag = false;

            if (pnmRender != null)
            {
                // The window handle is narrowed to 32 bits for the native call.
                pnmPrimaryDeviceSurface = pnmRender->CreatePrimaryDeviceSurface((Int32)hwnd.ToInt64());
                if (pnmPrimaryDeviceSurface != null)
                {
                    pnmPrimaryDeviceSurface->SetPresentImmediate(PresentImmediate);
                    // Success needs both a created surface and a passing Test; the surface pointer
                    // is not returned.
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
            // Returns the node pointer widened to a handle, or 0 when no renderer exists.
            nmRender* pnmRenderLocal = pnmRender;

            if (pnmRenderLocal != null)
            {
                RetVal = (Int64)pnmRenderLocal->CreateNode();
            }
            return (UInt64)RetVal;
        }
    };
}
