namespace GalsaVan.Models {
	/// <summary>
	/// Holds one halal restaurant; Title is its city and Description its name.
	/// </summary>
	public class HotelsData{
		public int id { get; set; }
		public string Title { get; set; }
		public string Description { get; set; }
		public string Phone { get; set; }
		public string Address { get; set; }
	
	}
}
