/*
 * Serializable list of purchase records under the JSON name A1, created empty so Add works on a
 * new instance.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

public class ccIapPurchaseHistory
{
	//
	// SERIALIZABLE MEMBERS
	//

	[JsonProperty("A1")]
	public List<ccIapPurchaseRecord> Purchases { get; set; }


	//
	// METHODS
	//

	public ccIapPurchaseHistory() {
		Purchases = new List<ccIapPurchaseRecord>();
	}

	public void Add(ccIapPurchaseRecord record) {
		Purchases.Add(record);
	}
}
