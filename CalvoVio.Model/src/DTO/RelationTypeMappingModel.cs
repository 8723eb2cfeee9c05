namespace CalvoVio.Model.DTO
{
    /// <summary>
    /// Maps a relation to a relation type.
    /// </summary>
    public class RelationTypeMappingModel
    {
        public int RelationTypeMappingID { get; set; }
        public int RelationID { get; set; }
        public int RelationTypeID { get; set; }
    }
}
