using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text.Json;

namespace LorviNor.Services
{
    /// <summary>
    /// Asks Paystack's verify call; the caller's HttpClient carries the address, and the secret key
    /// is sent as the bearer token.
    /// </summary>
    public class PaystackService : IPaystackService
    {
        private readonly HttpClient _httpClient;

        public PaystackService(HttpClient httpClient, string secretKey)
        {
            _httpClient = httpClient;
            _httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", secretKey);
        }

        /// <summary>
        /// Paystack gives the amount in pesewas, so it is compared with expectedAmountGhs x 100; any
        /// other answer, or a failed call, is false.
        /// </summary>
        public async Task<bool> VerifyPayment(string reference, decimal expectedAmountGhs = 20.00m)
        {
            try
            {
                using var response = await _httpClient.GetAsync($"transaction/verify/{Uri.EscapeDataString(reference)}");
                if (!response.IsSuccessStatusCode)
                {
                    return false;
                }
                var data = (await response.Content.ReadFromJsonAsync<JsonElement>()).GetProperty("data");
                return data.GetProperty("status").GetString() == "success"
                    && data.GetProperty("amount").GetDecimal() == expectedAmountGhs * 100;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
