// Stand-in for the name the schedule files give the sub-object property change handler: the same delegate as Infragistics.Shared.SubObjectPropChangeEventHandler.
global using PropChangeEventHandler = Infragistics.Shared.SubObjectPropChangeEventHandler;
