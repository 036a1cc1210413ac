/*
 * Employee entity that holds only an integer key.
 */
namespace LorviNor.Models
{
    public class Employee
    {
        public int Id { get; set; }
    }
}
