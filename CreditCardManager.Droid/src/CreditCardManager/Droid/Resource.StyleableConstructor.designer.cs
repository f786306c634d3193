#pragma warning disable 1591

namespace CreditCardManager.Droid {
	
	
	/// <summary>
	///  Auto-generated class representing Android Resources
	/// </summary>
	public partial class Resource {
		
		public partial class Styleable {
			
			static Styleable() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Styleable() {
			}
		}
	}
}
#pragma warning restore 1591
