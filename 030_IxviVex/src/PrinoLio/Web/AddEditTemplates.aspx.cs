/*
 * Lets a user create, edit, save and delete XML template files kept in a Templates folder beside
 * the current Act database. On the first load the page fills the record-type and field lists and
 * lists the existing templates. Choosing a template reads its file into the text box and the
 * hidden name field. The save handlers write the text box to that name plus ".xml" and then reload
 * the parent window, while delete removes the file and rebuilds the list. Every file path is built
 * by GetTemplateFilePath from GetDatabaseTemplatesFolder, so each name must resolve inside that
 * folder.
 */
using Act.Framework.Contacts;
using Act.Web.Framework;
using Act.Web.Framework.Core;
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Web.UI.WebControls;

namespace PrinoLio.Web
{
  public class AddEditTemplates : Act.Web.Framework.Page
  {
    /// <summary>
    /// ASP.NET assigns protected fields whose names match control IDs in the markup, so these names
    /// must stay in step with the page's controls.
    /// </summary>
    protected HtmlHead Head1;
    protected HtmlForm Form1;
    protected Button btnSave;
    protected DropDownList cmbTemplateList;
    protected DropDownList cmbRecordType;
    protected DropDownList cmbFields;
    protected TextBox txtTemplate;
    protected HiddenField txtFilename;
    protected ScriptManager MainScriptManager;
    protected ScriptManager ScriptManager1;

    protected Dictionary<string, regionalSupport> supportLinks;

    protected override void OnPreInit( EventArgs e )
    {
      base.OnPreInit( e );

    }

    protected void Page_Load( object sender, EventArgs e )
    {
      try
      {
        // Every later step reads the framework through ACTSessionManager, so the request stops
        // here with a readable message instead.
        if( ACTSessionManager == null )
          throw new Exception( "Invalid access, please use your browser back button to return to the previous page." );

        // The lists are filled only on the first request; on postbacks view state restores them,
        // and refilling would reset the user's selection before the event handlers run.
        var firstTime = !Page.IsPostBack;
        if( firstTime )
        {
          LoadDropDowns();
          LoadTemplateList();
        }
      }

      catch( Exception ex )
      {
        // Message and stack trace are JavaScript-encoded so quotes and line breaks cannot end the
        // alert's string literal.
        ScriptManager.RegisterStartupScript(this, typeof(String), "AddEditTemplate", String.Format(@"alert('There was an error with this request.<br><br>{0}'); ", System.Web.HttpUtility.JavaScriptStringEncode(ex.Message + ex.StackTrace)), true);
      }
    }

		/// <summary>
		/// The template folder in the project that is associated with this database
		/// </summary>
		/// <returns>the path as a string</returns>
	protected string GetDatabaseTemplatesFolder()
	{
		string templatePath = string.Empty;
		try
		{
			string databaseTemplatePath = Path.GetDirectoryName( ACTSessionManager.Framework.ActDatabase.DatabasePath );
			templatePath = ACTSessionManager.Framework.CurrentDatabase;

			// Example: a database at C:\Data\Sales.pdb with CurrentDatabase "Sales" gives
			// C:\Data\Sales\Templates\, and the trailing separator is part of the result.
			templatePath = databaseTemplatePath + @"\" + templatePath + @"\Templates\";
		}
		catch( Exception ex )
		{
			templatePath = ex.Message;
		}

		return templatePath;
	}

	/// <summary>
	/// Builds the full path of a template file and makes sure it stays inside the template folder
	/// </summary>
	/// <returns>the full path as a string</returns>
	private static string GetTemplateFilePath( string templateFolder, string fileName )
	{
		var folder = Path.GetFullPath( templateFolder );
		// Without the added separator, a folder ending in \Templates would also prefix-match a
		// sibling such as \Templates2.
		if( !folder.EndsWith( Path.DirectorySeparatorChar.ToString() ) )
			folder += Path.DirectorySeparatorChar;
		// GetFullPath resolves ".." segments and Combine returns fileName alone when it is rooted,
		// so the prefix test catches both: folder C:\T\ with name ..\x.xml resolves to C:\x.xml
		// and throws.
		var path = Path.GetFullPath( Path.Combine( folder, fileName ) );
		if( !path.StartsWith( folder, StringComparison.OrdinalIgnoreCase ) )
			throw new ArgumentException( "Invalid template name: " + fileName );
		return path;
	}

	/// <summary>
	/// Loads a template list and selects template with the same name as the passed setTemplateName
	/// </summary>
	/// <param name="setTemplateName">Template name to load, should match Template Dropdown list text</param>
	protected void LoadTemplateList( string setTemplateName = null )
    {
      // Clearing first means the list is rebuilt from disk on each call, as after a delete.
      cmbTemplateList.Items.Clear();

      var prinoLio = new PrinoLio( ACTSessionManager );

      var files = prinoLio.LoadTemplateList(null);

      foreach( var file in files )
      {
        var fileName = Path.GetFileNameWithoutExtension( file );
        if( string.IsNullOrWhiteSpace( fileName ) )
          continue;
        bool selected = false;
          // The comparison is exact and case-sensitive; with the default null no file is marked,
          // so the inserted first entry shows.
          if (fileName == setTemplateName) selected = true;
         cmbTemplateList.Items.Add(
      	 new ListItem
      	 {
      	   Text = fileName,
      	   Value = file,
      	   Selected = selected
      	 } );
      }
      // A ListItem with a null value reports its Text as Value, so SelectedValue becomes "New
      // Template", the case cmbTemplateList_SelectedIndexChanged tests for.
      cmbTemplateList.Items.Insert( 0, new ListItem( "New Template", null ) );
    }

    protected void LoadDropDowns()
    {
      var supportedFields = new List<ContactFieldDescriptor>();

      // The object initializer runs after the constructor, so the "1" passed in is replaced and
      // this item's value is "-1"; the next one ends as "0".
      cmbRecordType.Items.Add( new ListItem( "Record", "1" )
      {
        Value = "-1"
      } );

      cmbRecordType.Items.Add(new ListItem("Record", "1")
      {
        Value = "0"
      });

      supportedFields.AddRange( ACTSessionManager.Framework.Contacts.GetContactFieldDescriptors() );
      supportedFields.Sort( ( ContactFieldDescriptor x, ContactFieldDescriptor y ) => x.DisplayName.CompareTo( y.DisplayName ) );

      // Load sorted description names by field
      foreach( ContactFieldDescriptor field in supportedFields )
      {
        // Text and value are both the display name, and the field whose ColumnName is IDValue
        // starts selected.
        cmbFields.Items.Add(
        new ListItem
        {
          Text = field.DisplayName,
          Value = field.DisplayName,
          Selected = field.ColumnName == "IDValue"
        } );
      }
    }

    public void btnSaveAs_Click( object sender, EventArgs e )
    {
      var valid = Page.IsValid;
      var message = "";

      if( !valid )
        return;

      // Disabled for the body and re-enabled in finally, all within this one request.
      btnSave.Enabled = false;

      try
      {
        // The name comes from the hidden field, so an empty name saves as ".xml".
        var saveName = txtFilename.Value + ".xml";
			var templateFolder = GetDatabaseTemplatesFolder();
			// GetFullPath does not touch the disk, so the path can be built before the folder
			// exists.
			var templatePath = GetTemplateFilePath( templateFolder, saveName );

			//make sure the template folder exists
			if( !Directory.Exists( templateFolder ) )
				Directory.CreateDirectory( Path.GetDirectoryName( templateFolder ) );

			// GetDirectoryName above only strips the folder's trailing separator
			// (C:\Data\Sales\Templates\ gives C:\Data\Sales\Templates), so the Templates folder
			// itself is created; WriteAllText then creates or overwrites the file.
			File.WriteAllText( templatePath, txtTemplate.Text );

			//add the template to the drop down list
			if( cmbTemplateList.Items.FindByText( txtFilename.Value ) == null )
			{
				// The value holds the full path so a later selection can read the file back.
				cmbTemplateList.Items.Add( new ListItem {Text = txtFilename.Value, Value = templatePath} );
				DropDownListUtility.SortDDL( cmbTemplateList );
			}
			//set this template to the new saved one
			cmbTemplateList.SelectedIndex = cmbTemplateList.Items.IndexOf( cmbTemplateList.Items.FindByText( txtFilename.Value ) );
			// The entry is found by text because it may have existed already or just been moved by
			// the sort.
			message = "Saved: " + saveName;
      }

		  catch( Exception ex )
		  {
			  ScriptManager.RegisterStartupScript( this, typeof( String ), "AddEditTemplates", @"alert('There was an error with this request.<br><br>" + System.Web.HttpUtility.JavaScriptStringEncode( PrinoLio.GetInnerException( ex ) ) + @"'); ", true );
		  }
		  finally
		  {
			  try
			  {
				  btnSave.Enabled = true;
			  }
			  catch
			  {
			  }
		  }

		  // ScriptManager keeps only the first script registered for a given type and key, so
		  // after an error alert under "AddEditTemplates" this one is not added and the parent is
		  // not reloaded.
		  ScriptManager.RegisterStartupScript( this, typeof( String ), "AddEditTemplates", String.Format( @"alert('saved as Template:<br>{0}'); parent.location.reload(false);", System.Web.HttpUtility.JavaScriptStringEncode( message ) ), true );
    }

    public void btnDelete_Click( object sender, EventArgs e )
    {
      var valid = Page.IsValid;
      var message = "";

      if( !valid )
        return;

      btnSave.Enabled = false;

      try
      {
        var deleteName = txtFilename.Value + ".xml";
			var templateFolder = GetDatabaseTemplatesFolder();
			var templatePath = GetTemplateFilePath( templateFolder, deleteName );

			//make sure the template folder exists
			if( !Directory.Exists( templateFolder ) )
				Directory.CreateDirectory( Path.GetDirectoryName( templateFolder ) );

			// A missing file raises nothing; message stays empty and the alert shows blank text.
			if( File.Exists( templatePath ) )
        {
          try
          {
            // A failed delete becomes a message instead of the generic error alert.
            File.Delete( templatePath );
            message = "Removed: " + deleteName;
            // The list is rebuilt from disk, then index 0, the New Template entry, is selected and
            // the editor cleared.
            LoadTemplateList();
            txtTemplate.Text = "";
            txtFilename.Value = "";
            cmbTemplateList.SelectedIndex = 0;
          }
          catch
          {
            message = "Could not delete file: " + deleteName;
          }
        }
      }
      catch( Exception ex )
      {
        ScriptManager.RegisterStartupScript( this, typeof( String ), "AddEditTemplates", @"alert('There was an error with this request.<br><br>" + System.Web.HttpUtility.JavaScriptStringEncode( PrinoLio.GetInnerException( ex ) ) + @"'); ", true );
      }
      finally
      {
        try
        {
          btnSave.Enabled = true;
        }
        catch
        {
        }
      }

      // Same key as the error alert, so the same first-registration rule applies here.
      ScriptManager.RegisterStartupScript( this, typeof( String ), "AddEditTemplates", String.Format( @"alert('{0}'); parent.location.reload(false);", System.Web.HttpUtility.JavaScriptStringEncode( message ) ), true );
    }

    /// <summary>
    /// Performs the same steps as btnSaveAs_Click, writing the name plus ".xml" over any existing
    /// file.
    /// </summary>
    public void btnSave_Click( object sender, EventArgs e )
    {
        var valid = Page.IsValid;
        var message = "";

        if (!valid)
            return;

        btnSave.Enabled = false;

        try
        {
            var saveName = txtFilename.Value + ".xml";
            var templateFolder = GetDatabaseTemplatesFolder();
            var templatePath = GetTemplateFilePath(templateFolder, saveName);

            //make sure the template folder exists
            if (!Directory.Exists(templateFolder))
                Directory.CreateDirectory(Path.GetDirectoryName(templateFolder));

            File.WriteAllText(templatePath, txtTemplate.Text);

            //add the template to the drop down list
            if (cmbTemplateList.Items.FindByText(txtFilename.Value) == null)
            {
                cmbTemplateList.Items.Add(new ListItem { Text = txtFilename.Value, Value = templatePath });
                DropDownListUtility.SortDDL(cmbTemplateList);
            }
            //set this template to the new saved one
            cmbTemplateList.SelectedIndex = cmbTemplateList.Items.IndexOf(cmbTemplateList.Items.FindByText(txtFilename.Value));
            message = "Saved: " + saveName;
        }

        catch (Exception ex)
        {
            ScriptManager.RegisterStartupScript(this, typeof(String), "AddEditTemplates", @"alert('There was an error with this request.<br><br>" + System.Web.HttpUtility.JavaScriptStringEncode(PrinoLio.GetInnerException(ex)) + @"'); ", true);
        }
        finally
        {
            try
            {
                btnSave.Enabled = true;
            }
            catch
            {
            }
        }

        ScriptManager.RegisterStartupScript(this, typeof(String), "AddEditTemplates", String.Format(@"alert('saved as Template:<br>{0}'); parent.location.reload(false);", System.Web.HttpUtility.JavaScriptStringEncode(message)), true);
    }

    protected void cmbTemplateList_SelectedIndexChanged( object sender, EventArgs e )
    {
      // The SelectedValue test covers the New Template entry through its Text fallback.
      if( cmbTemplateList.SelectedItem == null || cmbTemplateList.SelectedValue == null || cmbTemplateList.SelectedValue == "New Template" )
      {
        txtTemplate.Text = "";
        txtFilename.Value = "";
      }

      else
      {
        try
        {
				// SelectedValue is the path stored in the list item; any read failure is swallowed
				// and the editor keeps its previous text.
				txtTemplate.Text = File.ReadAllText(cmbTemplateList.SelectedValue);
          {
            // Stored without the extension because the save handlers append ".xml" again, so
            // saving rewrites the same file.
            txtFilename.Value = Path.GetFileNameWithoutExtension(cmbTemplateList.SelectedValue);
          }
        }
        catch
        {
        }
      }
    }

    protected override void OnInit( EventArgs e )
    {
      // Page_Load is attached by hand here, before the Load event can fire.
      InitializeComponent();
      base.OnInit( e );
    }

    private void InitializeComponent()
    {
      this.Load += new EventHandler( Page_Load );
    }
  }

}
