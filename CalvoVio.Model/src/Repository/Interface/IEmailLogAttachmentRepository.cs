using System;
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for email log attachment records.
    /// </summary>
    public interface IEmailLogAttachmentRepository
    {
        Int32 AddNewEmailLogAttachment(EmailLogAttachmentModel emailLogAttachmentModel);
    }
}
