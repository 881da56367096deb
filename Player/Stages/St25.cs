// Stage 25: four sliders by the door, set to 1, 0, 3, 2, unlock it.
using UnityEngine;

public partial class Stages
{
	public static void St25(Stage s)
	{
		ManagerSt25 m = s.Manager<ManagerSt25>();
		// Each slider takes the taps; its knob (BtnObj) moves up a step each tap.
		m.TenkeySSObj = s.Spot(3, "TenkeySS", "st25_slider_ss");
		GameObject up = s.CloseUp("TenkeySS", "st25_slider_up");
		m.SliderObj = new GameObject[4];
		m.BtnObj = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			m.SliderObj[i] = s.Place(up, "Slider" + (i + 1), -150 + 100 * i, 0, "st25_slider", 80, 240);
			m.BtnObj[i] = Make.Sprite("SliderKnob" + (i + 1), m.SliderObj[i], 0, -95, -1, "st25_slider_knob", false).gameObject;
		}

		s.Item(s.Bg[1], 1, "st1_manjyu_front");
		s.ItemCloseUp("st1_manjyu_front");
		s.ItemLine("st1_manjyu_front", "おいしそうなまんじゅうだにゃん。");
	}
}
