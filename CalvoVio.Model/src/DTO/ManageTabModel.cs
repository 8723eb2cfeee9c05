/*
 * A tab entry pairing a tab id and name with the SecurityKeyID it is tied to.
 */
namespace CalvoVio.Model.DTO
{
    public class ManageTabModel
    {
        public int TabID { get; set; }

        public string TabName { get; set; }

        public int SecurityKeyID { get; set; }
    }
}
