using Eco.UmlRt;
using Eco.UmlRt.Ocl;
using Eco.ObjectSpace;
using Eco.Impl;
using Eco.UmlRt.Impl;
using Borland.Delphi;
using Borland.Delphi.Classes;
using Borland.Delphi.SysUtils;

namespace Eco.Internal
{
  namespace Units
  {
  }
}
