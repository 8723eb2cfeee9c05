namespace CalvoVio.Model.DTO
{
    public class ZalveviaEnums
    {
        /// <summary>
        /// DashBoardComponentTypeID of a dashboard component wizard.
        /// </summary>
        public enum DashboardComponentType
        {
            Chart = 1,
            Table = 2
        }
    }
}
