/*
 * Holds an ID and a description for one service entry.
 */
namespace GalsaVan.Models {
	public class ServicesData{
		public int ID { get; set; }
		public string Description { get; set; }	
	
	}
}
