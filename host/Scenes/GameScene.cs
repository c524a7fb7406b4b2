// The "Game" scene: its objects come in the next issue.
using System;

namespace Courage.Host
{
    public static class GameScene
    {
        public static void Build()
        {
            Console.WriteLine("[scene] Game: the Game scene's objects come in the next issue");
        }
    }
}
