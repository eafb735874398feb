// Stand-in for the outside library KeyGen: Form1 only constructs SimpleAES (field crypt) and
// calls none of its members, so the class holds nothing.
namespace KeyGen
{
    public class SimpleAES
    {
    }
}
