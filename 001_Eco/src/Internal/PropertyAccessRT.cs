using Borland.Delphi;

namespace Eco.Internal
{
  namespace Units
  {
  }
}
