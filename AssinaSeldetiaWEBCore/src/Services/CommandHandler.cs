/*
 * Runs any Command by calling its Execute method, with no handling around it.
 */
namespace AssinaSeldetiaWEBCore.Services
{
    public class CommandHandler
    {
        public void Run(Command command)
        {
            command.Execute();
        }
    }
}
