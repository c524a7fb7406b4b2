using UnityEngine;

/// <summary>
/// Помощник для работы с Colors
/// </summary>
public static class ColorUtils
{
	/// <summary>
	/// Устанавливает красный компонент цвета.
	/// </summary>
	/// <returns>Цвет с измененным значением <param name="value">Value</param>.</returns>
	/// <param name="color">Color.</param>
	/// <param name="value">Value.</param>
	public static Color GetColorWith_SetR(this Color color, float value)
	{
		// Returns a new Color and leaves the input unchanged. The value is not clamped.
		return new Color(value, color.g, color.b, color.a);
	}

	/// <summary>
	/// Устанавливает зеленый компонент цвета.
	/// </summary>
	/// <returns>Цвет с измененным значением <param name="value">Value</param>.</returns>
	/// <param name="color">Color.</param>
	/// <param name="value">Value.</param>
	public static Color GetColorWith_SetG(this Color color, float value)
	{
		return new Color(color.r, value, color.b, color.a);
	}

	/// <summary>
	/// Устанавливает синий компонент цвета.
	/// </summary>
	/// <returns>Цвет с измененным значением <param name="value">Value</param>.</returns>
	/// <param name="color">Color.</param>
	/// <param name="value">Value.</param>
	public static Color GetColorWith_SetB(this Color color, float value)
	{
		return new Color(color.r, color.g, value, color.a);
	}

	/// <summary>
	/// Устанавливает альфа компонент цвета.
	/// </summary>
	/// <returns>Цвет с измененным значением <param name="value">Value</param>.</returns>
	/// <param name="color">Color.</param>
	/// <param name="value">Value.</param>
	public static Color GetColorWith_SetA(this Color color, float value)
	{
		// For example, (1, 0.5, 0, 0.8) with 0 gives (1, 0.5, 0, 0). The glass uses this to start
		// transparent.
		return new Color(color.r, color.g, color.b, value);
	}
}
