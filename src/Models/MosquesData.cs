namespace GalsaVan.Models {
	/// <summary>
	/// Holds one mosque with its city, name, phone and address.
	/// </summary>
	public class MosquesData{
		public int id { get; set; }
		public string City { get; set; }
		public string Title { get; set; }
		public string Phone { get; set; }
		public string Address { get; set; }
	
	}
}
