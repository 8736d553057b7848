/*
 * One purchase attempt as saved under short JSON names: the SKU, whether the store answered, the
 * result as an int, a receipt, and creation and update times.
 */
using System;
using Newtonsoft.Json;

public class ccIapPurchaseRecord
{
	//
	// SERIALIZABLE MEMBERS
	//

	[JsonProperty("A2")]
	public string Sku { get; set; }

	[JsonProperty("B1")]
	public bool IsCompleted { get; set; }

	[JsonProperty("B2")]
	public int Result { get; set; }

	[JsonProperty("B3")]
	public string Receipt { get; set; }

	[JsonProperty("C1")]
	public DateTime CreatedAt { get; set; }

	[JsonProperty("C2")]
	public DateTime UpdatedAt { get; set; }


	//
	// WRAPPER PROPERTIES
	//

	[JsonIgnore]
	public ccIapPurchaseResult Status {
		// A typed view over Result; it is not serialized itself, so Result carries the saved
		// value.
		get { return (ccIapPurchaseResult) Result; }
		set { Result = (int) value; }
	}


	//
	// METHODS
	//

	public ccIapPurchaseRecord() {}

	public ccIapPurchaseRecord(string sku) {
		Sku = sku;
		CreatedAt = DateTime.Now;
		UpdatedAt = CreatedAt;
	}
}
