/*
 * Describes a package on a fixed quote version as a decimal price and a reference string, with
 * neither member required.
 */
namespace CalvoVio.Model.DTO
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "")]
    public class FixedQuoteVersionPackage
    {
        
        [DataMember()]
        public decimal PackagePrice { get; set; }
        [DataMember()]
        public string PackageReference { get; set; }                       
    }
}
