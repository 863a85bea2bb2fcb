//
using DalnoVan.RdrAccess;
//
public class CEldeniaStr
{
}
