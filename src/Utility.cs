/*
 * Decides whether forms use right-to-left layout. The result is true only when the thread
 * culture's LCID is exactly 1025, Arabic (Saudi Arabia).
 */
namespace SFAdministrationTool
{
    class Utility
    {
        public static bool isLayoutRightToLeftEnv()
        {
            bool result = false;

            if (1025 == System.Threading.Thread.CurrentThread.CurrentCulture.LCID)
            {
                result = true;
            }

            return result;
        }
    }
}
