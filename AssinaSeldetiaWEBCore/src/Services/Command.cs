/*
 * Abstract base whose subclasses supply a single internal Execute operation.
 */
namespace AssinaSeldetiaWEBCore.Services
{
    public abstract class Command
    {
        internal abstract void Execute();
    }
}
