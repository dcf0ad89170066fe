namespace Pulsar {
#if WINDOWS || XBOX
	static class Program {
		static void Main() {
			using (Game game = new Game())
				game.Run();
		}
	}
#endif
}
