/*
 * Wraps one Target string for a private file.
 */
using System.ComponentModel.DataAnnotations;

namespace Selvevel.Food.Shop.Client
{
	public class ShopPrivateFile
	{
		public string Target { get; set; }
	}
}
