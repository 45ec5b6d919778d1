using System.Runtime.CompilerServices;

namespace TorsaLin.Model
{
}
