/*
 * Looks up the association records kept for a contact and filters them by the role text stored in
 * their RoleX field. Each query asks the ActLibrary passed to the constructor for an association
 * manager, giving the contact as both arguments, then fetches that contact's associations and
 * scans them in order. The filters differ: one tests exact equality, one tests substring
 * containment, and two accept either an exact match or either of two composite role strings.
 */
using System;
using System.Collections.Generic;
using Act.Framework;
using Act.Framework.Associations;
using Act.Framework.Contacts;
using Act.Framework.MutableEntities;

namespace IxviVex
{
	public class Relationships
	{
		/// <summary>
		/// The role is read with 'as String', so a role that is missing or not a string becomes
		/// null and matches only when _Role is null too.
		/// </summary>
		public bool relationshipExists(Contact _Contact, string _Role)
		{
			Boolean t_Return = false;
			AssociationManager t_AssociationManager = al.actfwk.Associations.GetAssociationManager(_Contact, _Contact);
			Association[] t_Associations = t_AssociationManager.GetAssociations(_Contact);
			foreach (Association t_Association in t_Associations)
			{
				String t_RoleField = t_Association.Fields[StandardField.RoleX] as String;
				if (t_RoleField == _Role)
				{
					t_Return = true;
					break;
				}
			}

			return t_Return;
		}
		private ActLibrary al
		{
			get { return ha; }
		}
		readonly private ActLibrary ha;

		public Relationships(ActLibrary _ActLibrary)
		{
			ha = _ActLibrary;
		}

		public Association[] getRelatedContacts(Contact _Contact)
		{
			AssociationManager t_AssociationsManager = al.actfwk.Associations.GetAssociationManager(_Contact, _Contact);
			Association[] t_Associations;
			t_Associations = t_AssociationsManager.GetAssociations(_Contact);
			return t_Associations;
		}
		/// <summary>
		/// Returns EntityTwo of the first association whose role contains _Role2; for example,
		/// 'Manager' matches 'Account Manager'. The result is null when nothing matches or when
		/// EntityTwo is not a Contact.
		/// </summary>
		public Contact getRelatedContact(Contact _Contact, String _Role2)
		{
			Contact t_Return = null;
			AssociationManager t_AssociationsManager = al.actfwk.Associations.GetAssociationManager(_Contact, _Contact);
			Association[] t_Associations = t_AssociationsManager.GetAssociations(_Contact);
			for (int t_EnumeratedRelationship = 0; t_EnumeratedRelationship < t_Associations.Length; t_EnumeratedRelationship++)
			{
				Association t_Association = t_Associations[t_EnumeratedRelationship];
				// An error on one association is swallowed and the scan moves on; a null _Role2
				// makes Contains throw on every entry, so the result is null.
				try
				{
					if (t_Association.Fields[StandardField.RoleX] != null)
					{
						if (t_Association.Fields[StandardField.RoleX].ToString().Contains(_Role2))
						{
							t_Return = t_Association.EntityTwo as Contact;
							break;
						}
					}
				}
				catch
				{ }
			}
			return t_Return;
		}
		/// <summary>
		/// Collects EntityTwo from every association that passes the combined role test. An entry
		/// is null where EntityTwo is not a Contact, and the list is empty rather than null when
		/// nothing matches. Unlike getRelatedContact, no exception is caught here.
		/// </summary>
		public List<Contact> getRelatedContacts(Contact _Contact, string _Role2)
		{
			List<Contact> t_Return = new List<Contact>();
			AssociationManager t_AssociationsManager = al.actfwk.Associations.GetAssociationManager(_Contact, _Contact);
			Association[] t_Associations = t_AssociationsManager.GetAssociations(_Contact);
			foreach (Association t_Association in t_Associations)
			{ if (t_Association.Fields[StandardField.RoleX] != null) { if ((t_Association.Fields[StandardField.RoleX].ToString() == _Role2 || t_Association.Fields[StandardField.RoleX].ToString().Contains("entityType=contact;entityID;field=" + _Role2)) || t_Association.Fields[StandardField.RoleX].ToString().Contains(_Role2 + "entityType=division;entityID=")) { t_Return.Add(t_Association.EntityTwo as Contact); } } }

			return t_Return;
		}
		/// <summary>
		/// Applies the same role test as getRelatedContacts but keeps each Association itself, so
		/// callers can still read its other Fields.
		/// </summary>
		public List<Association> getRelationships(Contact _Contact, string _Role2)
		{
			List<Association> t_Return = new List<Association>();
			AssociationManager t_AssociationsManager = al.actfwk.Associations.GetAssociationManager(_Contact, _Contact);
			Association[] t_Associations = t_AssociationsManager.GetAssociations(_Contact);
			foreach (Association t_Association in t_Associations)
			{ if (t_Association.Fields[StandardField.RoleX] != null) { if ((t_Association.Fields[StandardField.RoleX].ToString() == _Role2 || t_Association.Fields[StandardField.RoleX].ToString().Contains("entityType=contact;entityID;field=" + _Role2)) || t_Association.Fields[StandardField.RoleX].ToString().Contains(_Role2 + "entityType=division;entityID=")) { t_Return.Add(t_Association); } } }

			return t_Return;
		}

	}
}
