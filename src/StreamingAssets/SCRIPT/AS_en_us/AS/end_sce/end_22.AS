Ending 22
end()
