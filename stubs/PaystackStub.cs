// Stand-in for Paystack, a billing service that is not rebuilt here: an HttpMessageHandler that
// answers the verify call. Every reference is unpaid unless a test's own call to MarkPaid says
// otherwise.
using System.Net;
using System.Net.Http.Json;

namespace Stubs
{
    public class PaystackStub : HttpMessageHandler
    {
        private readonly Dictionary<string, int> _paid = new();

        public void MarkPaid(string reference, int amountPesewas)
        {
            _paid[reference] = amountPesewas;
        }

        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            // Any non-empty bearer token is accepted here, whereas Paystack answers 401 to a
            // secret key it does not recognise.
            if (request.Headers.Authorization is not { Scheme: "Bearer", Parameter.Length: > 0 })
            {
                return Task.FromResult(new HttpResponseMessage(HttpStatusCode.Unauthorized));
            }

            var reference = Uri.UnescapeDataString(request.RequestUri!.AbsolutePath.Split("/transaction/verify/").Last());
            if (!_paid.TryGetValue(reference, out var amount))
            {
                return Task.FromResult(new HttpResponseMessage(HttpStatusCode.BadRequest)
                {
                    Content = JsonContent.Create(new { status = false, message = "Transaction reference not found" })
                });
            }

            return Task.FromResult(new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = JsonContent.Create(new
                {
                    status = true,
                    message = "Verification successful",
                    data = new { status = "success", reference, amount, currency = "GHS" }
                })
            });
        }
    }
}
