/*
 * OrderWithInfo with no extra members, so it starts with empty Lines and ID -1.
 */
namespace SolviTo.DataService.Objects
{
    public class InventoryOrder : OrderWithInfo
    {
    }
}
