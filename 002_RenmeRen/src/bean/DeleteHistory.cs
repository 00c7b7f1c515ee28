/*
 * An empty class with no members; its instances carry no data.
 */
namespace RenmeRen.bean
{ 
    public class DeleteHistory
    {
    }
}
