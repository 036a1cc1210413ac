/*
 * Declares an async payment check by reference against an expected amount, defaulting to 20.00.
 */
using System.Threading.Tasks;

namespace LorviNor.Services
{
    public interface IPaystackService
    {
        Task<bool> VerifyPayment(string reference, decimal expectedAmountGhs = 20.00m);
    }
}
