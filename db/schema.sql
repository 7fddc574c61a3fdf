-- Schema of the Systems stores module (PostgreSQL). Names are unquoted, so PostgreSQL folds them
-- to lower case; ADO.NET finds columns such as "HardwareId" case-insensitively.
create table departments (departmentid serial primary key, departmentname text not null);
create table employees (employeeid serial primary key, departmentid int not null references departments,
  shortname text not null);
create table hardwareitems (hardwareid serial primary key, name text not null, producttype char(1) not null);
create table suppliers (supplierid serial primary key, suppliername text not null, location text,
  contactperson text, phone text, address text, emailid text, website text, module char(1) not null);
create table indents (indentid serial primary key, module char(1) not null,
  departmentid int not null references departments, indentdate date);
create table indentitems (indentid int not null references indents on delete cascade,
  hardwareid int not null references hardwareitems, brand text, quantity int not null,
  useby int not null, quantityissued int not null default 0, indentremarks text, issueremarks text,
  primary key (indentid, hardwareid));
create table purchaseorders (poid serial primary key, ponumber text not null, podate date,
  departmentid int not null references departments, producttype char(1) not null,
  supplierid int not null references suppliers);
create table poitems (poid int not null references purchaseorders on delete cascade,
  hardwareid int not null references hardwareitems, brand text, specifications text,
  quantity numeric not null, unitrate numeric not null);
create table receipts (receiptid serial primary key, poid int not null references purchaseorders,
  billno text, billdate date, amount numeric, othercharges text);
create table receiptitems (receiptid int not null references receipts, hardwareid int not null,
  quantity numeric not null);
create table components (componentid serial primary key, indentid int not null references indents,
  hardwareid int not null references hardwareitems, itemcode text not null unique, brand text,
  installationdate date, warrantyexpireson date, serviceprovider text, servicecontactnumber text);
create table defectivecomponents (serialno serial primary key,
  componentid int not null references components, problemdescription text, defunctsince date,
  status char(1) not null default 'N', actiontaken text);
create table repairs (repairid serial primary key, serialno int not null references defectivecomponents,
  serviceprovider text, billno text, billdate date, amount int, contactnumber text, warrantyupto date);
