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
        /// Successful, with a false or incomplete result
        /// </summary>
        public const int S_FALSE = 1;
    }
}
