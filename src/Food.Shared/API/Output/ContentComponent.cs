namespace Selvevel.Food.Shared.API.Output
{
    /// <summary>
    /// A named piece of web shop content.
    /// </summary>
    public class ContentComponent
    {
        public string Name { get; set; }

        public string Content { get; set; }
    }
}
