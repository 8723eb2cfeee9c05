/*
 * A pair of strings named name and value, in lower case.
 */
namespace CalvoVio.Model.DTO
{
    public class NameValueModel
    {
        public string name { get; set; }
        public string value { get; set; }
    }
}
