
/*
 * Holds a file format's numeric id and name as two public, settable fields.
 */
namespace CalvoVio.Model.Repository
{
	public class FileFormat
    {
		public int FileFormatId;
		public string FileFormatName;
	}

}
