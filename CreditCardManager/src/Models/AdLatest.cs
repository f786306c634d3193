/*
 * Entity whose single timestamp property is also its primary key.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace CreditCardManager.Models
{
    public class AdLatest
    {
        [Key]
        public DateTime Date { get; set; }
    }
}
