using Eco.UmlRt;
using Eco.UmlRt.Impl;
using Borland.Delphi;

namespace Eco.Internal
{
  namespace Units
  {
  }
}
