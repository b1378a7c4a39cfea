Create Table Diary (RecordId integer, Title text, DateOfEntry datetime, TextOfEntry text);
Create Table Users (UserName text, Password text);
Create Table PersonalInformation (Name text, Address1 text, Address2 text, City text, State text, Zip text, Email text);
