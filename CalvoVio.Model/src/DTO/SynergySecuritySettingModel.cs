namespace CalvoVio.Model.DTO
{
    /// <summary>
    /// Has no members; an instance carries no data.
    /// </summary>
    public class SynergySecuritySettingModel
    {
    }
}
