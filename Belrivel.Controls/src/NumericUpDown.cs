namespace Belrivel.Controls
{
	/// <summary>
	/// Numeric up-down whose value is set and read through calls, as the device settings edit it.
	/// </summary>
	public class NumericUpDown : System.Windows.Forms.NumericUpDown
	{
		public void SetValue(double Value)
		{
			this.Value = (decimal)Value;
		}

		public decimal GetValue()
		{
			return Value;
		}
	}
}
