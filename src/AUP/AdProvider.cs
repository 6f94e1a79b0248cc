/*
 * Plain data record for one ad provider's id, name and policy link.
 */
using System;
using UnityEngine;
namespace AUP
{
[Serializable]
public class AdProvider{
	public string company_id;
	public string company_name;
	public string policy_url;
}
}
