// Small working replacement for the SMS gateway, which can't be had here: an HttpMessageHandler that
// takes POST send and GET balance, keeps accepted messages in its outbox and takes one credit each.
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;

namespace Stubs
{
    public class SmsGatewayStub : HttpMessageHandler
    {
        private readonly string _apiKey;
        private int _credit;

        public SmsGatewayStub(string apiKey, int credit)
        {
            _apiKey = apiKey;
            _credit = credit;
        }

        public List<(string To, string Message)> Outbox { get; } = new();

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            if (!request.Headers.TryGetValues("X-Api-Key", out var keys) || !keys.Contains(_apiKey))
            {
                return new HttpResponseMessage(HttpStatusCode.Unauthorized);
            }

            switch (request.Method.Method, request.RequestUri!.AbsolutePath.TrimEnd('/').Split('/').Last())
            {
                case ("GET", "balance"):
                    return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(_credit.ToString()) };
                case ("POST", "send"):
                    var body = await request.Content!.ReadFromJsonAsync<JsonElement>(cancellationToken);
                    var to = body.GetProperty("to").GetString();
                    var message = body.GetProperty("message").GetString();
                    if (string.IsNullOrWhiteSpace(to) || string.IsNullOrWhiteSpace(message) || _credit <= 0)
                    {
                        return new HttpResponseMessage(HttpStatusCode.BadRequest);
                    }
                    Outbox.Add((to, message));
                    _credit--;
                    return new HttpResponseMessage(HttpStatusCode.OK);
                default:
                    return new HttpResponseMessage(HttpStatusCode.NotFound);
            }
        }
    }
}
