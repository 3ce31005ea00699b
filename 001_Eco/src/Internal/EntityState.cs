using Eco.UmlRt;
using Eco.ObjectSpace;
using Eco.Impl;
using Borland.Delphi;
using Borland.Delphi.Classes;
using Borland.Delphi.Common;
using Borland.Delphi.Math;
using Borland.Delphi.SysUtils;
using Borland.Delphi.Rtl;
using Borland.Delphi.Strutils;
using Eco.UmlRt.Impl;

namespace Eco.Internal
{
  namespace Units
  {
  }
}
