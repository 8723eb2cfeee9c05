/*
 * Two-valued outcome enum: success is fixed at 0 and error at 1.
 */
namespace CalvoVio.Model.DTO
{
    public enum status
    {
        success = 0,
        error = 1
    }
}
