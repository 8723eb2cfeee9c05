// Namespaces that files name in using directives but take no type from.
namespace CalvoVio.Model.DAO
{
}

namespace CalvoVio.Helper.SortingHelper
{
}
