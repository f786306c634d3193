/*
 * Entity identified solely by its name, which serves as primary key.
 */
using System.ComponentModel.DataAnnotations;

namespace CreditCardManager.Models
{
    public class Bank
    {
        [Key]
        public string Name { get; set; }
    }
}
