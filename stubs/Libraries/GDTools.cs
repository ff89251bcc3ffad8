// Stand-in for Fenvato.GDTools, the maker's library, which no registry serves. Only the alias in
// KeyParser.cs names anything in it.
namespace Fenvato.GDTools
{
    public static class GDCONSTANTS
    {
        public static class GDFUNCTION
        {
            public static class Lh
            {
                public static class Sabre
                {
                }
            }
        }
    }
}
