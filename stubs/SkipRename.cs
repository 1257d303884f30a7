// Stand-in for the obfuscator's Beebyte.Obfuscator.SkipRename attribute: a marker only.
using System;

namespace Beebyte.Obfuscator
{
    public class SkipRename : Attribute
    {
    }
}
