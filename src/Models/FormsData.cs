/*
 * Holds an id, a title and a URL string for one form.
 */
namespace GalsaVan.Models
{
    public class FormsData
    {
        public int id { get; set; }
        public string Title { get; set; }
        public string URL { get; set; }

    }
}
