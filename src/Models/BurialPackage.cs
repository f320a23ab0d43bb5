/*
 * Holds an ID and a description for one burial package.
 */
namespace GalsaVan.Models {
	public class BurialPackage{
		public int ID { get; set; }
		public string Description { get; set; }	
	
	}
}
