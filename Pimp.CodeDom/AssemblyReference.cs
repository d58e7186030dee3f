using System.Security.Cryptography;
using System.Security.Policy;

namespace Pimp.CodeDom
{
    public partial class AssemblyReference : IAssemblyReference
    {
    }
}
