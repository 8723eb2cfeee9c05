/*
 * Defines a named, labelled parameter with an optional type number, its data as a string, and
 * nullable multi-select, active and deleted flags.
 */
using System;

using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class Parameter : BaseModel<int?>
    {
        [Key]
        public int ParameterID {get; set;}
        public string Name {get; set;}
        public string Label {get; set;}
        public int? Type {get; set;}
        public string ParameterData {get; set;}
        public bool? IsMultiSelect {get; set;}
        public bool? IsActive {get; set;}
        public bool? IsDeleted {get; set;}
    }
}
