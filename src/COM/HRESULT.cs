namespace Solnetro.COM
{
	/// <summary>
	/// Common Result Code Values
	/// </summary>
	public static class HRESULT
    {
        /// <summary>
        /// Successful
        /// </summary>
        public const int S_OK = 0;

        /// <summary>
        /// Failed
        /// </summary>
        public const int S_FAIL = 1;
    }
}
