namespace QuadaVan.Commons
{
    /// <summary>
    /// Kind of failure carried by a WorkDoneNoData. It has a meaning only when IsOk is false.
    /// </summary>
    public enum WorkDoneStatus
    {
        /// <summary>
        /// Unexpected failure (exception, export, loading)
        /// </summary>
        GENERIC_ERROR,
        /// <summary>
        /// Failure while reading or writing the database
        /// </summary>
        DAO_ERROR,
        /// <summary>
        /// Business rule refused by a service; the message is meant for the user
        /// </summary>
        SERVICE_ERROR
    }
}
