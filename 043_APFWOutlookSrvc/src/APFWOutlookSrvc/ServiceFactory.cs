using System;
using System.Web;
using System.ServiceModel;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Activation;
using System.ServiceModel.Description;
using System.ServiceModel.Channels;
using System.Security.Cryptography;

namespace APFWOutlookSrvc
{
   // The factory creates a CommonServiceHost, which applies the behavior
   // in OnOpening.
   public class CommonServiceHostFactory : ServiceHostFactory
   {
      /// <summary>
      /// Referenced from service activation so that hosted services get the custom host rather than
      /// the default one.
      /// </summary>
      protected override ServiceHost CreateServiceHost(Type serviceType, Uri[] baseAddresses)
      {
         return new CommonServiceHost(serviceType, baseAddresses);
      }
   }

   // Host that adds the behavior which sets the InstanceProvider.
   public class CommonServiceHost : ServiceHost
   {
      public CommonServiceHost()
      {
      }

      public CommonServiceHost(Type serviceType, params Uri[] baseAddresses)
         : base(serviceType, baseAddresses)
      {
      }

      // In OnOpening (which is the only time right now when we can validly make changes), we create
      // our own behavior (there isn't one defined in the configuration) and add it to the
      // behavior list.
      protected override void OnOpening()
      {
         // Added before base.OnOpening so the behavior is part of the description when the runtime
         // is built.
         this.Description.Behaviors.Add(new CommonServiceBehavior());
         base.OnOpening();
      }
   }
}
