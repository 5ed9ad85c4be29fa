// Stand-in for Ac.Products.Licence (Ac.Products.Licence.LicenceStatus).
namespace Ac.Products.Licence
{
    public enum LicenceStatus { NotFound, Expired, Valid }
}
