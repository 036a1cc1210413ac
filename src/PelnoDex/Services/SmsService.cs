using System.Net.Http.Json;

namespace PelnoDex.Services
{
    /// <summary>
    /// Speaks plain JSON to the gateway at the caller's HttpClient address: POST send and GET
    /// balance, with the API key in the X-Api-Key header.
    /// </summary>
    public class SmsService : ISmsService
    {
        private readonly HttpClient _httpClient;
        private readonly string _senderId;

        public SmsService(HttpClient httpClient, string apiKey, string senderId)
        {
            _httpClient = httpClient;
            _httpClient.DefaultRequestHeaders.Add("X-Api-Key", apiKey);
            _senderId = senderId;
        }

        public async Task<bool> SendSmsAsync(string recipient, string message)
        {
            try
            {
                using var response = await _httpClient.PostAsJsonAsync("send", new { to = recipient, from = _senderId, message });
                return response.IsSuccessStatusCode;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public Task<bool> SendOtpAsync(string phoneNumber, string code)
        {
            return SendSmsAsync(phoneNumber, $"Your verification code is {code}");
        }

        public Task<string> GetBalanceAsync()
        {
            return _httpClient.GetStringAsync("balance");
        }
    }
}
