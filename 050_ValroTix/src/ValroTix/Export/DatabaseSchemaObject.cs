/*
 * Gathers table schemas, pick lists, users and layouts into one object for export.
 */
using System.Collections.Generic;
using ValroTix.Core;
using Newtonsoft.Json;

namespace ValroTix.Export
{
  public class DatabaseSchemaObject
  {
    public List<TableSchemaForExport> TableSchemas { get; set; }

    public List<ActPickList> Picklists { get; set; }

    public List<DatabaseUser> Users { get; set; }

    public List<ActLayout> ActLayouts { get; set; }

    public DatabaseSchemaObject()
    {
      // All four lists start empty, not null, so callers can add to them at once after
      // construction.
      TableSchemas = new List<TableSchemaForExport>();
      Picklists = new List<ActPickList>();
      Users = new List<DatabaseUser>();
      ActLayouts = new List<ActLayout>();
    }
  }
}
