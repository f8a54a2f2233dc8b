namespace C
{
    // Base of the manager's launcher (MainControllerFactory); Program.Main opens the main form
    internal abstract class ConfigControllerBase
    {
    }
}
