/*
 * Links a policy and a policy version to a quote and a quote version; it carries no [Key]
 * attribute, and apart from its own ID every link is a nullable int.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
    
    public class QuoteVersionAssignPolicy
    {
        public int QuoteVersionAssignPolicyID { get; set; }
        public Nullable<int> PolicyID { get; set; }
        public Nullable<int> QuoteID { get; set; }
        public Nullable<int> QuoteVersionID { get; set; }
        public Nullable<int> PolicyVersionID { get; set; }
        public Nullable<bool> IsAssignPolicyVersion { get; set; }
    }
}
