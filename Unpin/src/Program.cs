/*
 * Passes the first two command-line arguments to Remover.UnpinIco unchanged.
 */
namespace Unpin
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Remover.UnpinIco(args[0], args[1]);
        }
    }
}
