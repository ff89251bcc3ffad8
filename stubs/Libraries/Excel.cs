// Stand-in for Microsoft.Office.Interop.Excel, which no registry serves. Only the alias in
// AscendKeys.cs names it.
namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
    }
}
