/*
 * Customer contact record stored through the Entity Framework context and validated by MVC model
 * binding on registration.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace newwwww.Models
{
    [MetadataType(typeof(CustomerContact))]          //Attribute
   public class CustomerContact
    {
        public int Id { get; set; }
        [Required(ErrorMessage = "Name should be Alpahbets")]
        public string Name { get; set; }
        [Required(ErrorMessage = "Invalid Email address")]
        [DataType(DataType.EmailAddress)]
        public string Email { get; set; }
        /// <summary>
        /// Sets only a maximum of 11 characters; Phone is not Required, so a missing value passes.
        /// </summary>
        [StringLength(11,ErrorMessage="Invalid Phone number")]
        public string Phone { get; set; }
        [Required]
        public string Company { get; set; }
        /// <summary>
        /// When present, must be 6 to 20 characters; a missing password still passes because there
        /// is no Required.
        /// </summary>
        [StringLength(20, MinimumLength = 6, ErrorMessage = "Invalid Password Length")]
        public string PassWord { get; set; }
        [Required]
        public string Address { get; set; }
     }
}
