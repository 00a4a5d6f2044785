using System;

namespace QuadaVan.Commons
{
    /// <summary>
    /// Result of an operation that returns a value of type T on success.
    /// </summary>
    public class WorkDone<T> : WorkDoneNoData
    {
        protected WorkDone()
        {
        }

        /// <summary>
        /// Value returned by the operation; default(T) on failure
        /// </summary>
        public T Data { get; private set; }

        /// <summary>
        /// True when Data is not null
        /// </summary>
        public bool HasData
        {
            get { return Data != null; }
        }

        public static WorkDone<T> BuildOk(T data)
        {
            return new WorkDone<T> { IsOk = true, Data = data };
        }

        public static new WorkDone<T> BuildError(WorkDoneStatus status, string message)
        {
            return new WorkDone<T> { IsOk = false, Status = status, ErrorMessage = message };
        }

        /// <summary>
        /// The message is the one of the innermost exception.
        /// </summary>
        public static new WorkDone<T> BuildError(WorkDoneStatus status, Exception exception)
        {
            return BuildError(status, exception.GetBaseException().Message);
        }
    }
}
