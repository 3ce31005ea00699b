using Eco.UmlRt;
using Borland.Delphi;
using Eco.UmlRt.Impl;

namespace Eco.Internal
{
  namespace Units
  {
  }
}
