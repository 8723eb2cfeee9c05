/*
 * Names a version and its file, with a creation timestamp that cannot be null.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class UpdaterVersionModel
    {
        public string FileName { get; set; }

        public string VersionName { get; set; }

        public DateTime VersionCreated { get; set; }
    }
}
