/*
 * Outcome objects for data operations: the base type holds a success flag, an error message and an
 * error type, and the generic type adds a payload. The value constructor marks success, and the
 * error-type constructors mark failure.
 */
namespace PelvoLin.Core.Data.Models
{
    public class DataProcessingResult<T> : DataProcessingResult
    {
        public T Result { get; set; }

        public DataProcessingResult(T result) : base(true)
        {
            Result = result;
            Succeeded = true;
        }

        /// <summary>
        /// Result keeps default(T) on this failure path, so callers must check Succeeded before
        /// reading it.
        /// </summary>
        public DataProcessingResult(DataProcessingErrorTypes errorType) : base(errorType)
        {
            Succeeded = false;
        }

        public DataProcessingResult() : base(true)
        {
        }
    }

    public class DataProcessingResult
    {
        public bool Succeeded { get; set; }
        public string ErrorMessage { get; set; }
        public DataProcessingErrorTypes ErrorType { get; set; }

        /// <summary>
        /// With no argument the result counts as a success, and ErrorType keeps its default enum
        /// value.
        /// </summary>
        public DataProcessingResult(bool succeeded = true)
        {
            Succeeded = succeeded;
        }

        public DataProcessingResult(DataProcessingErrorTypes errorType)
        {
            ErrorType = errorType;
            Succeeded = false;
        }
    }
}
