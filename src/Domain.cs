/*
 * Serializable id and title record, plus the domain popup's action string.
 */
using System;

[Serializable]
public class Domain : Model{
	public string id;
	public string title;
	public static string UPDATE_UI = "Domain.UPDATE_UI";
}
