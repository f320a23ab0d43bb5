namespace GalsaVan.Models {
	/// <summary>
	/// Holds the address of the immediate service page.
	/// </summary>
	public class ImmediateData{
		public string Url { get; set; }
	
	}
}
