/*
 * Icon sizes per target store or platform, with NOTSET as the default zero value.
 */
namespace SytaTia.Models.Pcl.Types
{
	public enum IconType
	{
		NOTSET,

		IOS120,
		IOS152,
		IOS167,
		IOS180,

		ITunes1024,
		
		ITunes87,
		ITunes80,
		ITunes58,

		Android36,
		Android48,
		Android72,
		Android96,

		GooglePlay512
	}
}
