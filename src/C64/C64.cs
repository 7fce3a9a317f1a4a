using System.Windows.Forms;

namespace C64
{
    public delegate void ZyklusDelegate();
    public delegate void BreakPointDelegate();
    public delegate void AnimationRefreshDelegate();
    public delegate void KeyhookDelegate();
 
}
