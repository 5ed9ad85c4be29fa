/*
 * Holds one CNC command entry (its command, code, dimension, length and tolerance) and raises
 * PropertyChanged from each property setter through one shared helper.
 */
namespace TelvaVia.ElementExtentions.StorageClasses.CNC.DataClasses
{
	using System.ComponentModel;

	public class CncCommandInfo : INotifyPropertyChanged
	{
		private CncCommand command;
		/// <summary>
		/// Starts as an empty string rather than null, so the parameterless constructor still
		/// leaves a non-null code.
		/// </summary>
		private string commandCode = string.Empty;
		private double commandLength;
		private double commandTolerance;
		private double dimensionFromStartEnd;

		public CncCommandInfo()
		{
		}

		/// <summary>
		/// Writes fields directly, so no PropertyChanged fires during construction; the dimension
		/// comes before the length in argument order.
		/// </summary>
		public CncCommandInfo(CncCommand command, string commandCode, double dimensionFromStartEnd,
			double commandLength, double commandTolerance)
		{
			this.command = command;
			this.commandCode = commandCode;
			this.dimensionFromStartEnd = dimensionFromStartEnd;
			this.commandLength = commandLength;
			this.commandTolerance = commandTolerance;
		}

		public event PropertyChangedEventHandler PropertyChanged;

		public CncCommand Command
		{
			get => this.command;
			// Each setter raises the event even when the new value equals the old one.
			set { this.command = value; this.OnPropertyChanged(nameof(this.Command)); }
		}

		public string CommandCode
		{
			get => this.commandCode;
			set { this.commandCode = value; this.OnPropertyChanged(nameof(this.CommandCode)); }
		}

		public double DimensionFromStartEnd
		{
			get => this.dimensionFromStartEnd;
			set { this.dimensionFromStartEnd = value; this.OnPropertyChanged(nameof(this.DimensionFromStartEnd)); }
		}

		public double CommandTolerance
		{
			get => this.commandTolerance;
			set { this.commandTolerance = value; this.OnPropertyChanged(nameof(this.CommandTolerance)); }
		}

		public double CommandLength
		{
			get => this.commandLength;
			set { this.commandLength = value; this.OnPropertyChanged(nameof(this.CommandLength)); }
		}

		private void OnPropertyChanged(string propertyName)
		{
			// With no subscribers, the null-conditional call does nothing.
			this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
