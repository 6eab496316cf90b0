/*
 * Declares PostInstallTaskMode with two values, AfterVersionPick and AfterFirstConnect.
 */
namespace Fendezo.Muitine.Core.Application.Registration
{
	public enum PostInstallTaskMode 
	{
		AfterVersionPick,
		AfterFirstConnect
	}
}
