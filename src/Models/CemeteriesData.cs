/*
 * Holds an ID, title, two address lines, name, phone and image for one cemetery.
 */
namespace GalsaVan.Models {
	public class CemeteriesData{
		public int ID { get; set; }
		public string Title { get; set; }
		public string Address1 { get; set; }
		public string Address2 { get; set; }
		public string Name { get; set; }
		public string Phone { get; set; }
		public string Image { get; set; }
	
	}
}
