using Eco.UmlRt;
using Eco.ObjectSpace;
using Eco.Impl;
using Borland.Delphi;
using Borland.Delphi.Classes;
using Borland.Delphi.Common;
using Borland.Delphi.Math;
using Borland.Delphi.SysUtils;
using Borland.Delphi.Rtl;
using Eco.UmlRt.Impl;
using Borland.Delphi.System;

namespace Eco.Internal
{
  namespace Units
  {
  }
}
