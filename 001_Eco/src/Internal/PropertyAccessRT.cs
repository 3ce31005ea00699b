using Borland.Delphi;
using Borland.Delphi.Classes;
using Borland.Delphi.Types;
using Borland.Delphi.SysUtils;
using Borland.Delphi.Common;
using Eco.ObjectSpace;
using Borland.Delphi.Rtl;
using Borland.Delphi.System;
using Borland.Delphi.Windows;

namespace Eco.Internal
{
  namespace Units
  {
  }
}
