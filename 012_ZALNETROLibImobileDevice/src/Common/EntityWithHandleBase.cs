/*
 * Holds a handle from CreateHandle and frees it through FreeHandle once, on Dispose or
 * finalization; the default value means no handle.
 */
using System;


namespace ZALNETRO.LibImobileDevice.Common
{
    public abstract class EntityWithHandleBase<THandle>: IDisposable
    where THandle: struct
    {
        protected abstract THandle CreateHandle();
        public THandle Handle { get; private set; }

        /// <summary>
        /// Until a subclass calls this, Handle stays default and disposal frees nothing.
        /// </summary>
        protected void Initialize()
        {
            Handle = CreateHandle();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~EntityWithHandleBase()
        {
            Dispose(false);
        }

        protected virtual void FreeHandle() {}

        protected virtual void Dispose(bool disposing)
        {
            if (!Handle.Equals(default(THandle)))
            {
                FreeHandle();
                
                // Resetting makes later Dispose calls skip FreeHandle.
                Handle = default(THandle);
            }
        }
    }
}
