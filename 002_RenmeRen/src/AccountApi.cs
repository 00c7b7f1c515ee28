using Flurl.Http;
using RenmeRen.bean;
namespace RenmeRen
{
    /// <summary>
    /// Declares no members, so it has no behaviour of its own.
    /// </summary>
    public class AccountApi
    {
       
    }
}
