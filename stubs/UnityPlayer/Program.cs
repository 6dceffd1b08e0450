// Stand-in for the Unity player's start: opens SplashScene and reads typed commands, one a line,
// until quit, Application.Quit or the end of input.
using System;
using System.Text;

namespace UnityPlayer {

    public static class Program {
        public static void Main() {
            Console.OutputEncoding = Encoding.UTF8;
            Player.Boot();
            string line;
            while ((line = Console.ReadLine()) != null) {
                if (!Player.Command(line)) break;
            }
        }
    }
}
