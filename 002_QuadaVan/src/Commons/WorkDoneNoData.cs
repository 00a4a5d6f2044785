using System;
using System.Collections.Generic;
using System.Linq;

namespace QuadaVan.Commons
{
    /// <summary>
    /// Result of an operation that returns no value: success, or a status and a message.
    /// Instances are immutable, so OK and ERROR can be shared.
    /// </summary>
    public class WorkDoneNoData
    {
        private static readonly WorkDoneNoData _ok = new WorkDoneNoData { IsOk = true };
        private static readonly WorkDoneNoData _error = new WorkDoneNoData { IsOk = false, Status = WorkDoneStatus.GENERIC_ERROR };

        protected WorkDoneNoData()
        {
        }

        /// <summary>
        /// True when the operation succeeded
        /// </summary>
        public bool IsOk { get; protected set; }

        /// <summary>
        /// Kind of failure; meaningful only when IsOk is false
        /// </summary>
        public WorkDoneStatus Status { get; protected set; }

        /// <summary>
        /// Message of the failure; null on success
        /// </summary>
        public string ErrorMessage { get; protected set; }

        /// <summary>
        /// Success without data
        /// </summary>
        public static WorkDoneNoData OK
        {
            get { return _ok; }
        }

        /// <summary>
        /// Failure without message (GENERIC_ERROR)
        /// </summary>
        public static WorkDoneNoData ERROR
        {
            get { return _error; }
        }

        public static WorkDoneNoData BuildError(WorkDoneStatus status, string message)
        {
            return new WorkDoneNoData { IsOk = false, Status = status, ErrorMessage = message };
        }

        /// <summary>
        /// The message is the one of the innermost exception.
        /// </summary>
        public static WorkDoneNoData BuildError(WorkDoneStatus status, Exception exception)
        {
            return BuildError(status, exception.GetBaseException().Message);
        }

        /// <summary>
        /// Result of a validation (for example a search criterion's IsValid): OK when there is no
        /// message, otherwise a GENERIC_ERROR whose message joins the messages, one a line.
        /// </summary>
        public static WorkDoneNoData Build(IEnumerable<string> errorMessages)
        {
            if (errorMessages == null || !errorMessages.Any())
            {
                return OK;
            }
            return BuildError(WorkDoneStatus.GENERIC_ERROR, string.Join(Environment.NewLine, errorMessages));
        }
    }
}
