// Stand-in for SeltaTro.Controls.GraphicsCE, the device's native drawing and keyboard wrappers in
// ZENDALIA_Controls.dll. The library calls IsKeyLocked directly.
using System.Windows.Forms;

namespace SeltaTro.Controls
{
    public static class GraphicsCE
    {
        public static bool IsKeyLocked(Keys keyVal)
        {
            return Control.IsKeyLocked(keyVal);
        }
    }
}
