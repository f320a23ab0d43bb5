namespace GalsaVan.Models {
	/// <summary>
	/// Holds one gallery entry; a Title of "Video" makes Description the page to open.
	/// </summary>
	public class GalleryData{
		public string Title { get; set; }
		public string Description { get; set; }
		public string Image { get; set; }
	
	}
}
