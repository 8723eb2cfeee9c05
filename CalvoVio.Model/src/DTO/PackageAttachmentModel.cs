/*
 * One attachment on a package: the file path and name, the package id and name, and the attachment
 * type id and name, with audit fields. The name fields sit beside their ids and are set
 * separately.
 */
namespace CalvoVio.Model.DTO
{
    using System;

    public class PackageAttachmentModel
    {
        public int PackageAttachmentID { get; set; }

        public string PackageAttachmentPath { get; set; }

        public int PackageID { get; set; }

        public string PackageName { get; set; }

        public string AttachmentName { get; set; }

        public int AttachmentTypeID { get; set; }

        public string AttachmentTypeName { get; set; }

        public int? CreatedUser { get; set; }

        public int? UpdatedUser { get; set; }

        public DateTime? CreatedAt { get; set; }

        public DateTime? UpdatedAt { get; set; }
    }
}
