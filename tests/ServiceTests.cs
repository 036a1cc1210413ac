/*
 * Checks payment verification and SMS sending through services given an HttpClient whose handler
 * answers every request. The last test instead points the client at a port where nothing listens.
 */
using LorviNor.Services;
using PelnoDex.Services;
using Stubs;

namespace Tests
{
    public class ServiceTests
    {
        private static HttpClient Client(HttpMessageHandler handler) => new(handler) { BaseAddress = new Uri("http://localhost/") };

        [Fact]
        public async Task A_payment_is_verified_only_when_paid_with_the_expected_amount()
        {
            var paystack = new PaystackStub();
            var service = new PaystackService(Client(paystack), "sk_test_registry");
            // Only REF-PAID is marked paid. Passing an expected amount of 25.00m makes that same
            // reference fail, and an empty reference gives false.
            paystack.MarkPaid("REF-PAID", 2000);

            Assert.False(await service.VerifyPayment("REF-UNPAID"));
            Assert.True(await service.VerifyPayment("REF-PAID"));
            Assert.False(await service.VerifyPayment("REF-PAID", 25.00m));
            Assert.False(await service.VerifyPayment(""));
        }

        [Fact]
        public async Task An_sms_and_an_otp_reach_the_outbox_and_each_takes_a_credit()
        {
            // Five credits, less one for each of the two accepted messages, leaves the 3 that the
            // balance check expects.
            var gateway = new SmsGatewayStub("sms-key", 5);
            var sms = new SmsService(Client(gateway), "sms-key", "REGISTRY");

            Assert.True(await sms.SendSmsAsync("0244000000", "Plot A1 registered"));
            Assert.True(await sms.SendOtpAsync("0244000000", "482913"));
            Assert.Equal("3", await sms.GetBalanceAsync());
            Assert.Equal(("0244000000", "Plot A1 registered"), gateway.Outbox[0]);
            // The OTP goes out as a message containing the code.
            Assert.Contains("482913", gateway.Outbox[1].Message);
        }

        [Fact]
        public async Task A_refused_or_failed_send_gives_false()
        {
            var sms = new SmsService(Client(new SmsGatewayStub("sms-key", 1)), "sms-key", "REGISTRY");
            // An empty recipient is refused without spending the single credit, so the next send
            // still succeeds and the third finds no credit left.
            Assert.False(await sms.SendSmsAsync("", "Plot A1 registered"));
            Assert.True(await sms.SendSmsAsync("0244000000", "Plot A1 registered"));
            Assert.False(await sms.SendSmsAsync("0244000000", "Plot B2 registered"));

            // Nothing listens on port 1, so the connection fails, and SendSmsAsync must turn that
            // into false rather than throw.
            var unreachable = new SmsService(new HttpClient { BaseAddress = new Uri("http://localhost:1/") }, "sms-key", "REGISTRY");
            Assert.False(await unreachable.SendSmsAsync("0244000000", "Plot A1 registered"));
        }
    }
}
