// The team select table: one carousel button per country (flag, name label, tagged collider), the
// sensor trigger at the carousel's selection zone and the triclops portrait.
using UnityEngine;

public static partial class Scenes
{
	private static void TeamSelectScene(GameObject root, ccScene scene)
	{
		var carousel = Child<ccTeamCarousel>(root, "Carousel");
		// The carousel turns around (-16, 0) with radius 17: its selection zone is at (1, 0).
		var sensor = Child(carousel.gameObject, "Sensor", typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(ccSensorTrigger));
		sensor.transform.localPosition = new Vector3(1f, 0f, 0f);
		sensor.GetComponent<Rigidbody2D>().isKinematic = true;
		sensor.GetComponent<BoxCollider2D>().isTrigger = true;
		sensor.GetComponent<ccSensorTrigger>().TriggerTags = new[] { ccTags.TAG_TEAM_SELECT_BUTTON };
		for (int i = 0; i < ccCountryInfo.NumCountries; i++)
		{
			var button = Child(carousel.gameObject, "Team" + i, typeof(ccFlag), typeof(BoxCollider2D), typeof(ccTeamSelectButton));
			button.tag = ccTags.TAG_TEAM_SELECT_BUTTON;
			button.GetComponent<ccFlag>().Sprites = new Sprite[ccCountryInfo.NumCountries];
			Child<UILabel>(button, "Name");
		}
		Child<ccTriclopsViewWidget>(root, "Triclops");
	}
}
