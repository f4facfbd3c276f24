/*
 * Builds a WCF service object for each incoming message, choosing the concrete class by the
 * service type the provider was created with and the database named in a message header.
 * ApplicationService objects are cached per database key and shared. Application and IMAP services
 * come straight from their caches, while contact, activity and attachment services are built new
 * on each call around the cached ApplicationService. Both caches belong to one provider instance
 * and are read and filled under a single lock. ReleaseInstance does nothing, so cached objects
 * live as long as the provider.
 */
using System;
using System.Collections.Generic;
using System.Web;

using System.ServiceModel.Dispatcher;
using System.ServiceModel;
using Act.Shared.Sync;
using Act.Outlook.Service.Desktop;
using Act.Outlook.Service.Interfaces;
using Act.Framework.ComponentModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using Act.Outlook.Win.Integration;
namespace APFWOutlookSrvc
{
   public class CommonInstanceProvider : IInstanceProvider
   {
      /// <summary>
      /// Service implementation type from the service description; GetInstance compares it against
      /// five concrete types to decide what to build.
      /// </summary>
      private readonly Type _serviceType;
      /// <summary>
      /// ApplicationService cache keyed by the DatabaseInfoKey header value, shared by every
      /// service type this provider builds.
      /// </summary>
      private Dictionary<string, IApplicationService> applicationServiceList = new Dictionary<string, IApplicationService>();
      /// <summary>
      /// IMAPService cache per database key, each built over the cached ApplicationService for the
      /// same key.
      /// </summary>
      private Dictionary<string, IIMAPService> imapServiceList = new Dictionary<string, IIMAPService>();
      /// <summary>
      /// Guards both dictionaries, which are not safe for concurrent writes when calls arrive
      /// together.
      /// </summary>
      private readonly object _cacheLock = new object();
       // Constructor - just set the ServiceType to the serviceType passed in.
   public CommonInstanceProvider(Type serviceType)
   {
      _serviceType = serviceType;
   }
   
   // GetInstance - one of the two method calls that need to be implemented
   // from IInstanceProvider.  This method is called when an instance context
   // is created, and the object returned is used to extend the InstanceContext
   // object
   public object GetInstance(InstanceContext instanceContext)
   {
      // Passes a null message, so the header read throws and is caught, db stays null, and the
      // result is null.
      return this.GetInstance(instanceContext, null);
   }
   
   // GetInstance (with parameter)
   // This method gets called whenever a new Instance Context is created. 
   public object GetInstance(InstanceContext instanceContext, Message message)
   {
      //get instance of current database info

      IDatabaseInfo db = null;

      string dbKey=string.Empty;
      try 
      {
         
          // The header names the database for this call; a missing header or a failing lookup ends
          // in the empty catch with db still null.
          dbKey= message.Headers.GetHeader<string>("DatabaseInfoKey", "http://sage.act.outlook.integration");
         db = APFWHistoryService.GetDatabaseInfoWithEncryptedPwd(dbKey);
		 
	  }
	  catch {
		}
      
      lock (_cacheLock)
      {
      if (_serviceType == typeof(Act.Outlook.Win.Integration.ApplicationService))
      {
         if (db != null)
         {
            if (!applicationServiceList.ContainsKey(dbKey))
            {
               applicationServiceList[dbKey] =  new Act.Outlook.Win.Integration.ApplicationService(db);
            }
            return applicationServiceList[dbKey] as IApplicationService;
         }
      }

      if (_serviceType == typeof(Act.Outlook.Win.Integration.ContactService))
      {
         if (db != null)
         {
            if (!applicationServiceList.ContainsKey(dbKey))
            {
               applicationServiceList[dbKey] = new Act.Outlook.Win.Integration.ApplicationService(db);
            }
            // A new wrapper on every call, but with a shared core: two calls with key K get
            // distinct ContactService objects over one ApplicationService.
            return new Act.Outlook.Win.Integration.ContactService(applicationServiceList[dbKey]) as IContactService;
         }
      }

      if (_serviceType == typeof(Act.Outlook.Win.Integration.ActivityService))
      {
         if (db != null)
         {
            if (!applicationServiceList.ContainsKey(dbKey))
            {
               applicationServiceList[dbKey] = new Act.Outlook.Win.Integration.ApplicationService(db);
            }
            return new Act.Outlook.Win.Integration.ActivityService(applicationServiceList[dbKey]) as IActivityService;
         }
      }

      if (_serviceType == typeof(Act.Outlook.Win.Integration.ActivityAttachmentService))
      {
         if (db != null)
         {
            if (!applicationServiceList.ContainsKey(dbKey))
            {
               applicationServiceList[dbKey] = new Act.Outlook.Win.Integration.ApplicationService(db);
            }
            return new Act.Outlook.Win.Integration.ActivityAttachmentService(applicationServiceList[dbKey]) as IActivityAttachmentService;
         }
      }

      if (_serviceType == typeof(Act.Outlook.Win.Integration.IMAPService))
      {
         if (db != null)
         {
            if (!applicationServiceList.ContainsKey(dbKey))
            {
               applicationServiceList[dbKey] = new Act.Outlook.Win.Integration.ApplicationService(db);
            }
            // Cached like ApplicationService, so repeated calls with the same key return the same
            // IMAPService object.
            if (!imapServiceList.ContainsKey(dbKey))
            {
               imapServiceList[dbKey] = new Act.Outlook.Win.Integration.IMAPService(applicationServiceList[dbKey]);
            }
            return imapServiceList[dbKey] as IIMAPService;
         }
      }
      }
      // Reached when db is null or the service type is none of the five handled types.
      return null;
   }

   // ReleaseInstance - implementation required by IInstanceProvider.  This is called
   // when the service instance is being disposed or recycled.
      public void ReleaseInstance(InstanceContext instanceContext, object instance)
      {
      }
   }
}
