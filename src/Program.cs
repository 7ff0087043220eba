namespace _490final
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
            using (FinalGame game = new FinalGame())
            {
                game.Run();
            }
        }
    }
}
