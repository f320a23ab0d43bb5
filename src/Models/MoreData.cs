namespace GalsaVan.Models {
	/// <summary>
	/// Holds one menu entry; Section1 is its title, Section2 and Section3 its details.
	/// </summary>
	public class MoreData{
		public string Section1 { get; set; }
		public string Section2 { get; set; }
		public string Section3 { get; set; }
		public string Image { get; set; }
	
	}
}
