/*
 * Base for menu screens; the screens manager is handed in through Init before the screen is
 * activated.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Rendania.View
{
    public class ScreenController : HexMB
    {
        protected IScreensManager    screensManger;

        public void     Init(IScreensManager screensManger)
        {
            this.screensManger = screensManger;
        }
    }
}
