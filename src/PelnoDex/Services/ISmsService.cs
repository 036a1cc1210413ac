namespace PelnoDex.Services
{
    /// <summary>
    /// Each send returns false rather than throwing when a message does not go out.
    /// </summary>
    public interface ISmsService
    {
        /// <summary>Send a plain single message.</summary>
        Task<bool> SendSmsAsync(string recipient, string message);

        /// <summary>Send the OTP message.</summary>
        Task<bool> SendOtpAsync(string phoneNumber, string code);

        /// <summary>Returns the remaining balance.</summary>
        Task<string> GetBalanceAsync();
    }
}
