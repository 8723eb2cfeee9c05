/*
 * Carries a single error message string, which is null until set.
 */
namespace CalvoVio.Model.DTO
{
    public class ExternalPageModel
    {
        public string ErrorMessage { get; set; }
    }
}
